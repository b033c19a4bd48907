/*
 * Holds one static LoadAd method, which takes no arguments and returns nothing.
 */
using Project.Table;

namespace Project.Application.Advertisements
{
    public class VictoryAdLoadService
    {
        public static void LoadAd()
        {
        }
    }
}
