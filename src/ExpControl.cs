using UnityEngine;
using UnityEngine.UI;

public class ExpControl : MonoBehaviour
{
    public Text lvTxt;
    public Image bar;

    public void Change(double lv, float value)
    {
        lvTxt.text = lv.ToString();
        bar.fillAmount = value;
    }

    public void Change(float value)
    {
        bar.fillAmount = value;
    }
}
