/*
 * Experience display: one overload sets the level text and the bar fill, the other sets only the
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpControl : MonoBehaviour
{
    public Text lvTxt;
    public Image bar;

    public void Change(double level, float value)
    {
        lvTxt.text = level.ToString();
        bar.fillAmount = value;
    }

    public void Change(float value)
    {
        bar.fillAmount = value;
    }
}
