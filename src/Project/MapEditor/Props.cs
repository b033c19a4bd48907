using UnityEngine;

namespace Project.MapEditor
{
    // 이름이 Props/ 프리팹 이름
    public class Props : MonoBehaviour
    {
    }
}
