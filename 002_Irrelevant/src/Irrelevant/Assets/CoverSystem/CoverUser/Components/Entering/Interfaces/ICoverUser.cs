namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces
{
    /// <summary>
    /// The actor that enters, moves in and fires from cover (CoverUser); the providers in this
    /// namespace do the work for it.
    /// </summary>
    public interface ICoverUser
    {
    }
}
