public enum MessageBoxButtonChoice
{
    None,
    Ok,
    OkAndCancel,
}
