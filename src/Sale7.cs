/*
 * The timed sale of SaleType.AirDrone: the drone: x3 offline profit, bought as "saleairdrone".
 */
public class Sale7 : SaleOffer
{
    protected override string productId { get { return "saleairdrone"; } }
    protected override double dollar { get { return 4; } }

    protected override void Grant()
    {
        if (GameManager.Instance.dataConfig.xOfflineProfit < 3)
        {
            GameManager.Instance.dataConfig.xOfflineProfit = 3;
        }
    }
}
