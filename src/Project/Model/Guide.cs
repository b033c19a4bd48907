/*
 * Static access to the saved guide flag and the stage level at which guides start; TurnOff saves
 * the flag as off.
 */
using Project.DataModel;
using UnityEngine;

namespace Project.Model
{
    public class Guide
    {
        public static bool IsOn
        {
            get
            {
                return Database.IsGuideOn();
            }
        }
        
        public static int MinStageLevel
        {
            get
            {
                // A fixed value of 2, not read from Database.
                return 2;
            }
        }

        public static void TurnOff()
        {
            Database.SetGuideOn(false);
        }
    }
}
