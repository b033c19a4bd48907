using UnityEngine;

namespace Project.Model
{
    /// <summary>
    /// 이 클래스는 어디서나 상수로 사용 가능한 옵션이 필요할 때 사용.
    /// </summary>
    public class Constant
    {
        public static readonly int DRAGON_AMOUNT = 16;
    }
}
