/*
 * Sorts devices into num test groups by the first character of the device's unique identifier, so
 * a given device always lands in the same group.
 */
using UnityEngine;

namespace SelviTix
{
    public class SystemInfo
    {
        public enum Group
        {
            None	= 0,
            A		= 1,
            B		= 2,
            C		= 3,
            D		= 4,
            E		= 5,				
        }

        public static Group GetGroup (int num)
        {
            // The character code is taken modulo num, plus one. For example, a first character '7'
            // (code 55) with num 3 gives 55 % 3 = 1, which is group 2 (B).
            var group = (int)(System.Convert.ToInt32(UnityEngine.SystemInfo.deviceUniqueIdentifier.ToCharArray()[0]) % (float)num) + 1;

            return (Group)group;
        }
    }
}
