namespace Leviathan.Core.BL.Models
{
    /// <summary>
    /// Purchase fee shown in a modal; not bound to JSON names by attributes.
    /// </summary>
    public class UsModalPurchaseFee
    {
        public UsModalPurchaseFee()
        {
        }

         // the description of the purchase
       public string PurchaseDescription { get; set; }

        // The fee for that purchase
        public double? PurchaseFee { get; set; }

        // Whether or not to hide the fee amount
        public bool PurchaseFeeHideAmt { get; set; }
        
    }
}
