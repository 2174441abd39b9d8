// Identifiers of the controls; GameButton and GameJoystick stand at global scope.
namespace ControlsIDs
{
}
