/*
 * HTML text, its original copy and a person's name parts.
 */
namespace Leviathan.Core.BL.Models
{
    public class USCpi
    {
       public string Html { get; set; }

       public string OriginalHtml { get; set; }

       public string FirstName { get; set; }

       public string MiddleInitial { get; set; }

       public string LastName { get; set; }

        /// <summary>
        /// Joins FirstName and LastName with one space, skipping MiddleInitial; null parts become
        /// empty, so two nulls give a single space.
        /// </summary>
        public string GetName()
        {
            return FirstName + " " + LastName;
        }
    }
}
