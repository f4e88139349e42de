/// <summary>
/// GDPR consent
/// </summary>
public enum GDPRConsent
{
     /// <summary>
     /// Unset means that no consent has been given yet.
     /// </summary>
     Unset,
     Accept,
     Deny
}
