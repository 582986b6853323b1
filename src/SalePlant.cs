/*
 * Pages through sale panels one at a time. On each enable it rebuilds panelShow from the five
 * panel entries, hiding and skipping every panel whose matching purchase flag in dataConfig is
 * set, so panelShow keeps the panel order. It then resets the page to 0 and shows one dot per
 * listed panel. NextSale and PreviewSale move the page within range and recolour the dots. setSale
 * activates only the panel at the current page and shows each arrow only when there are panels on
 * that side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SalePlant : MonoBehaviour
{
    public GameObject btnPreview, btnNext;
    public GameObject[] panel;
    public Image[] dot;

    /// <summary>
    /// Current position in panelShow, not in panel. It is reset to 0 on enable.
    /// </summary>
    private int indexSale;

    /// <summary>
    /// The unbought panels, in panel order. Pages and dots are both indexed by position in this
    /// list.
    /// </summary>
    public List<GameObject> panelShow = new List<GameObject>();

    private void OnEnable()
    {
        // OnEnable runs on every show, and without this clear the panels would be added again each
        // time.
        panelShow.Clear();

        if (GameManager.Instance.dataConfig.buyAllvip)
        {
            panel[0].SetActive(false);
        }
        else
            panelShow.Add(panel[0]);

        if (GameManager.Instance.dataConfig.buyGoldMember)
        {
            panel[1].SetActive(false);
        }
        else
            panelShow.Add(panel[1]);

        if (GameManager.Instance.dataConfig.buyGolden)
        {
            panel[2].SetActive(false);
        }
        else
            panelShow.Add(panel[2]);

        if (GameManager.Instance.dataConfig.buyAllCommon)
        {
            panel[3].SetActive(false);
        }
        else
            panelShow.Add(panel[3]);

        if (GameManager.Instance.dataConfig.buyAllUncommon)
        {
            panel[4].SetActive(false);
        }
        else
            panelShow.Add(panel[4]);



        indexSale = 0;

        // Dots past the number of listed panels are hidden. For example, with 3 unbought panels
        // and 5 dots, dots 3 and 4 are hidden.
        for (int i = 0; i < dot.Length; i++)
        {
            if (i >= panelShow.Count)
            {
                dot[i].gameObject.SetActive(false);
            }
            else
                dot[i].gameObject.SetActive(true);
            // The first dot is green and the rest are white, matching the reset to page 0.
            dot[i].color = i == 0 ? new Color32(0, 255, 107, 255) : new Color32(255, 255, 255, 255);

        }

        setSale();
    }

    public void NextSale()
    {
        indexSale++;
        // Clamps at the last page. With 3 panels the index goes 0, 1, 2 and then stays at 2. With
        // no panels it becomes -1, and setSale then matches no case.
        if (indexSale >= panelShow.Count - 1)
        {
            indexSale = panelShow.Count - 1;
        }

        // Only dots for listed panels are recoloured, so the hidden dots keep their colour.
        for (int i = 0; i < panelShow.Count; i++)
        {
            if (i != indexSale) dot[i].color = new Color32(255, 255, 255, 255);
            else
                dot[i].color = new Color32(0, 255, 107, 255);
        }


        setSale();

    }

    public void PreviewSale()
    {
        indexSale--;
        // Clamps at the first page.
        if (indexSale <= 0)
        {
            indexSale = 0;
        }

        for (int i = 0; i < panelShow.Count; i++)
        {
            if (i != indexSale) dot[i].color = new Color32(255, 255, 255, 255);
            else
                dot[i].color = new Color32(0, 255, 107, 255);
        }


        setSale();
    }


    /// <summary>
    /// Each case activates panelShow[indexSale] and deactivates the others. Next is shown only when
    /// panelShow.Count is greater than indexSale + 1, and Preview on every page above 0. Any index
    /// outside 0–4 changes nothing.
    /// </summary>
    private void setSale()
    {
        switch (indexSale)
        {
            case 0:

                // With a single panel both arrows stay hidden.
                if (panelShow.Count >= 2)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(false);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(false);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 0)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                        panelShow[i].SetActive(false);
                }



                break;
            case 1:

                if (panelShow.Count >= 3)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(true);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(true);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 1)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else

                        panelShow[i].SetActive(false);
                }



                break;
            case 2:


                if (panelShow.Count >= 4)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(true);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(true);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 2)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else

                        panelShow[i].SetActive(false);
                }




                break;
            case 3:

                if (panelShow.Count >= 5)
                {
                    btnNext.SetActive(true);
                    btnPreview.SetActive(true);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnPreview.SetActive(true);
                }
                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 3)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else

                        panelShow[i].SetActive(false);
                }



                break;
            case 4:

                // Page 4 is the last possible one, since at most five panels can be listed, so
                // Next is always hidden here.
                btnNext.SetActive(false);
                btnPreview.SetActive(true);

                for (int i = 0; i < panelShow.Count; i++)
                {
                    if (i == 4)
                    {
                        panelShow[i].SetActive(true);
                    }
                    else
                        panelShow[i].SetActive(false);
                }


                break;
        }




    }
}
