/*
 * Static store shared between the code that writes input and the code that reads it. Writers set
 * the raw fields directly or through the setters. Update copies each raw value into its New twin,
 * so readers of the New fields see a snapshot that only changes when Update runs. Update also
 * derives isRunning and rebuilds DataString, which the frame-rate readout appends to its text.
 */
using UnityEngine ;

public static class InputTps
{

    public static Vector3 CharacterNavigation = Vector3.zero;
    public static Vector3 CharacterNavigationNew = Vector3.zero;
    /// <summary>
    /// A move vector at or above this length counts as running.
    /// </summary>
    public static float runThreshold = 0.75f;
    public static Vector2 SetJoystickPositionXY = Vector2.zero;
    public static Vector2 SetJoystickPositionXYNew = Vector2.zero;
    public static Vector2 SetJoystickCentreXY = Vector2.zero;
    public static Vector2 SetJoystickCentreXYNew = Vector2.zero;
    public static float CameraRotationX = 0.0f;
    public static float CameraRotationY = 0.0f;
    public static float CameraRotationXNew = 0.0f;
    public static float CameraRotationYNew = 0.0f;
    public static bool isRunning;
    public static bool fireOrNotFire = false;
    public static bool fireOrNotFireNew = false;
    public static bool rotateOrNotRotate = false;
    public static bool rotateOrNotRotateNew = false;
    public static bool isCrouch = false;
    public static bool isCrouchNew = false;
    public static bool isJumping = false;
    public static bool isJumpingNew = false;
    public static bool weaponSelect = false;
    public static bool weaponSelectNew = false;
    public static bool weaponChange = false;
    public static bool weaponChangeNew = false;
    /// <summary>
    /// toggleWeapon has no New copy, and Update never reads or writes it.
    /// </summary>
    public static bool toggleWeapon = false;
    public static HudFPSShooting hud;
    public static string DataString;
    public static bool pauseInAction = false;
    public static bool pauseInActionNew = false;
    public static bool crouchInAction = false;
    public static bool crouchInActionNew = false;
    //-----------------------------------------------

    public static void Start()
    {
    }
    public static void Update()
    {
        CameraRotationXNew = CameraRotationX;
        CameraRotationYNew = CameraRotationY;
        isJumpingNew = isJumping;
        isCrouchNew = isCrouch;
        fireOrNotFireNew = fireOrNotFire;
        CharacterNavigationNew = CharacterNavigation;
        pauseInActionNew = pauseInAction;
        weaponSelectNew = weaponSelect;
        weaponChangeNew = weaponChange;
        // For example, a move of (0.6, 0, 0.6) has a length of about 0.85, which is at least 0.75,
        // so isRunning is true; (0.5, 0, 0) gives false.
        if (CharacterNavigationNew.magnitude >= runThreshold)
        {
            isRunning = true;
        }
        else
        {
            isRunning = false;
        }
        rotateOrNotRotateNew = rotateOrNotRotate;
        SetJoystickPositionXYNew = SetJoystickPositionXY;
        SetJoystickCentreXYNew = SetJoystickCentreXY;
        crouchInActionNew = crouchInAction;
        //----- do not transfer values
        DataString = "\n";
        DataString = DataString +
        "Camera : " + CameraRotationXNew + "," + CameraRotationYNew;
        DataString = DataString + ("\nMove : " + CharacterNavigationNew);
        DataString = DataString + ("\nJump : " + isJumpingNew);
        DataString = DataString + ("\nShoot : " + fireOrNotFireNew);
        DataString = DataString + ("\nweaponSelect : " + weaponSelectNew);
        DataString = DataString + ("\nweaponChange : " + weaponChangeNew);
        DataString = DataString + ("\npause : " + pauseInActionNew);
        DataString = DataString + ("\nSetJoystickPositionXYNew : " + SetJoystickPositionXYNew);
        DataString = DataString + ("\nSetJoystickCentreXYNew : " + SetJoystickCentreXYNew);
        DataString = DataString + ("\ncrouchInActionNew : " + crouchInActionNew);
    }
    /// <summary>
    /// Has no body, so calling it leaves isJumping unchanged.
    /// </summary>
    public static void IsJumping(bool Jumping)
    {
    }


    public static void SetMoveDirection(Vector3 moveDir)
    {
        // Stores the raw move; it reaches CharacterNavigationNew and isRunning at the next Update.
        CharacterNavigation = moveDir;
    }

    public static void SetInput(Vector2 rightStickInput)
    {
        // Scales the right stick by 0.1, so input (1, -0.5) gives rotations of 0.1 and -0.05.
        CameraRotationX = rightStickInput.x * 0.1f;
        CameraRotationY = rightStickInput.y * 0.1f;
    }

    public static void SetActive(bool m_IsActive)
    {
        // Sets the crouch-in-action flag, not isCrouch.
        crouchInAction = m_IsActive;
    }


}
