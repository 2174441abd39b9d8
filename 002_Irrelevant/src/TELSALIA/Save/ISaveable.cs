/*
 * Exchanges save data as untyped objects; setLoadData returns a bool.
 */
namespace TELSALIA.Save
{
    public interface ISaveable
    {
        object getSaveData();

        bool setLoadData(object a_loadData);
    }
}
