namespace RTSSV_Main_Control;

/// <summary>
/// The door as read from its open and closed switches by AuxBoard.GetDoorState.
/// </summary>
public enum DoorState
{
    UNDEFINED,
    DOOR_OPEN,
    DOOR_CLOSED
}
