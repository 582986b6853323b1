/*
 * The timed sale of SaleType.Fupa: one crop, unlocked, and 500 gems, bought as "salefupa".
 */
public class Sale5 : SaleOffer
{
    public ItemChoseProduct item;
    // Index into dataZiggProducts, set by Init and used by Grant.
    int ix;

    public void Init(string idProduct)
    {
        Init();
        ix = GameManager.Instance.GetIndexDataZigg(idProduct);
        item.Init(GameManager.Instance.dataConfig.dataZiggProducts[ix]);
    }

    protected override string productId { get { return "salefupa"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        DataZiggProduct data = GameManager.Instance.dataConfig.dataZiggProducts[ix];
        if (data.index == 0)
        {
            data.index = 1;
            for (int i = 0; i < data.normal.Length; i++)
            {
                data.normal[i] = 1;
            }
            if (GameManager.Instance.listLock.Remove(GameManager.Instance.GetBaseProduct(data.idProduct)))
            {
                GameManager.Instance.CountProductUnlock++;
            }
        }
        GameManager.Instance.Gem += 500;
        GameManager.Instance.CashPurchase += 500;
    }
}
