/*
 * The timed sale of SaleType.Wall: x5 offline profit, bought as "salewall".
 */
public class Sale7 : SaleOffer
{
    protected override string productId { get { return "salewall"; } }
    protected override double dollar { get { return 5; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.xOfflineProfit = 5;
        GameManager.Instance.dataConfig.x5Offline = true;
    }
}
