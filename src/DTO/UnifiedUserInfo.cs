/*
 * Holds a decoded login code's user data, expiry time and signature; code_verifier also carries
 * failure text.
 */
namespace NormeLor.Service.Plugin.UnifiedLogin.DTO;

public class UnifiedUserInfo
{

    public bool Success { get; set; }

    public string user_id { get; set; }
    public string name { get; set; }
    public string code_verifier { get; set; }
    public string Time { get; set; }
    public string Sign { get; set; } = "";
}
