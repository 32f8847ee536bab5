/*
 * Pair of shopper id and password, both held as strings.
 */
namespace Leviathan.Core.BL
{
    public class Login
    {
        public string ShopperId { get; set; }
        public string Password { get; set; }
    }
}
