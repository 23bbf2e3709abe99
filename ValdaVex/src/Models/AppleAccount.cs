/*
 * Plain container for five strings: email, name, token, real-user status and user id.
 */
namespace ValdaVex.Models
{
    public class AppleAccount
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        public string RealUserStatus { get; set; }
        public string UserId { get; set; }
    }
}
