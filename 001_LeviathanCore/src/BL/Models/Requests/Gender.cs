/*
 * Gender values Male zero, Female one and None two; RegisterManager treats None as not chosen.
 */
namespace Leviathan.Core.BL.Models.Requests
{   
    public enum Gender
    {
        Male,
        Female,
        None       
    }
}
