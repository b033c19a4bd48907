/*
 * Holds selectedUpgradeId as static state shared across callers, starting at 0.
 */
namespace Project.Model
{
    public class Intent
    {
        public static int selectedUpgradeId = 0;
    }
}
