/// <summary>
/// A plain holder of one object reference, with no behaviour.
/// </summary>
public class VALVIVEXNotification
{
    public object obj;
}
