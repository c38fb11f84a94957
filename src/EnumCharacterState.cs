namespace build.exeHandles.Operator
{
    /// <summary>
    /// The player states the joystick switches to, by their index in the state machine: Busy stands,
    /// Walk walks forward and Die walks back.
    /// </summary>
    public enum EnumCharacterState
    {
        Busy = 0,
        Walk = 1,
        Die = 2,
    }
}
