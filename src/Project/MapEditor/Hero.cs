using UnityEngine;

namespace Project.MapEditor
{
    // 히어로 시작 위치
    public class Hero : MonoBehaviour
    {
    }
}
