namespace DCCore.Network
{
    public class BuffInfo
    {
    }
}
