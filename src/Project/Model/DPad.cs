/*
 * Exposes the D-pad option as a static flag; every get and set goes straight to OptionData with no
 * cached copy.
 */
using Project.DataModel;

namespace Project.Model
{
    public class DPad
    {
        public static bool isOn
        {
            get
            {
                return OptionData.GetDPadIsOn();
            }

            set
            {
                OptionData.SetDPadIsOn(value);
            }
        }
    }
}
