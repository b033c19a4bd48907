/*
 * Shows each of four objects while the current stage level is below its threshold of 2, 6, 9 or
 * 16; at level 10 only toggle4 stays active.
 */
using Project.Model;

using UnityEngine;

public class UnlockCtrl : MonoBehaviour
{
    public GameObject toggle1;
    public GameObject toggle2;
    public GameObject toggle3;
    public GameObject toggle4;

    public void Unlock()
    {
        toggle1.SetActive(Level.GetCurrentStageLevel() < 2);
        toggle2.SetActive(Level.GetCurrentStageLevel() < 6);
        toggle3.SetActive(Level.GetCurrentStageLevel() < 9);
        toggle4.SetActive(Level.GetCurrentStageLevel() < 16); //레벨 조정 가능
    }
}
