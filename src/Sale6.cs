/*
 * The timed sale of SaleType.MonthPack: the month pack, 1000 gems, bought as "salemonthpack".
 */
public class Sale6 : SaleOffer
{
    protected override string productId { get { return "salemonthpack"; } }
    protected override double dollar { get { return 5; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.buyMonthPack = true;
        GameManager.Instance.Gem += 1000;
        GameManager.Instance.CashPurchase += 1000;
    }
}
