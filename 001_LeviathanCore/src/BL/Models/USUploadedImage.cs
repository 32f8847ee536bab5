/*
 * Record of an uploaded assignment image: its owning ids, column name, description, upload time,
 * and visibility and link flags. Keys match the property names.
 */
using System;

namespace Leviathan.Core.BL.Models
{
    public class USUploadedImage
    {


        public long AssignmentImageUploadID { get; set; }

        public long AssignmentID { get; set; }

        public long QuestionnaireID { get; set; }

        public string DBColumnName { get; set; }

        public string ShopperDescription { get; set; }

        public DateTime UploadDate { get; set; }

        public bool Visible { get; set; }

        public bool Linked { get; set; }

    }

}
