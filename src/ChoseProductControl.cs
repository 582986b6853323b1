/*
 * Product selection panel: Init hides the main UI objects and fills its slots with products whose
 * indexGround equals the given index, in baseProducts order. Close hides the panel and shows the
 * main UI again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoseProductControl : MonoBehaviour
{
    public ItemChoseProduct[] itemChoseProducts;

    public void Init(int index)
    {
        gameObject.SetActive(true);

        GameManager.Instance.uIControl.obj.SetActive(false);
        GameManager.Instance.uIControl.gameplayObj.SetActive(false);

        int count = 0;
        for (int i = 0; i < GameManager.Instance.baseProducts.Length; i++)
        {
            if (GameManager.Instance.baseProducts[i].indexGround == index)
            {
                // The product's id is looked up through GameManager, so each slot receives the
                // saved DataZiggProduct rather than the asset.
                itemChoseProducts[count].Init(GameManager.Instance.GetDataZigg(GameManager.Instance.baseProducts[i].idProduct));
                count++;
                // Filling stops once every slot is used, so any further matching products are not
                // shown.
                if (count >= itemChoseProducts.Length)
                    break;
            }
        }

        // Slots left over get null; for example, 5 slots and 2 matches leave slots 2 to 4 empty.
        if(count < itemChoseProducts.Length)
        {
            for (int i = count; i < itemChoseProducts.Length; i++)
            {
                // The cast gives null the DataZiggProduct type, so the right Init overload is
                // chosen.
                itemChoseProducts[i].Init((DataZiggProduct)null);
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameManager.Instance.uIControl.obj.SetActive(true);
        GameManager.Instance.uIControl.gameplayObj.SetActive(true);
    }
}
