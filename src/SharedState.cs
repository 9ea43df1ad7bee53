namespace App
{
    /// <summary>
    /// State shared by the port controllers; PortController creates one and nothing reads it yet.
    /// </summary>
    internal class SharedState
    {
    }
}
