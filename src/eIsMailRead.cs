/// <summary>
/// Mail.isRead: Mail sets 1 when the mail is read.
/// </summary>
public enum eIsMailRead
{
    UNREAD = 0,
    READ = 1,
}
