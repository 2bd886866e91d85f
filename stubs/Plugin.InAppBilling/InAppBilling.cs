// Stand-in for Plugin.InAppBilling (not served here). Nothing is ever bought on this phone: no
// purchase flow is started, so no activity result ever belongs to one, and the app stays unpaid.
namespace Plugin.InAppBilling
{
    public class InAppBillingImplementation
    {
        /// <summary>
        /// Android hands every activity result here so that a purchase flow in progress can end.
        /// Nothing is bought here, so no result completes a purchase and none is recorded.
        /// </summary>
        public static void HandleActivityResult(int requestCode, object resultCode, object data)
        {
        }
    }
}
