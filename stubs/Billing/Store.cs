// Stand-in for the in-app billing plug-in: every purchase answers unpaid, unless a test has set it paid.
namespace Billing
{
    /// <summary>
    /// The store answers each purchase at once through its callback. Nothing in the game sets
    /// the paid switch; only a test's own call to SetPaidForTest does.
    /// </summary>
    public static class Store
    {
        private static bool paid = false;

        public static void SetPaidForTest(bool value)
        {
            paid = value;
        }

        public static void Purchase(string productId, System.Action<bool> onResult)
        {
            if (onResult != null)
            {
                onResult(paid);
            }
        }
    }
}
