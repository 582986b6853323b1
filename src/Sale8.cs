/*
 * The timed sale of SaleType.RemoveAds: no more ads between taps, bought as "saleremoveads".
 */
public class Sale8 : SaleOffer
{
    protected override string productId { get { return "saleremoveads"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.buyFullAds = true;
    }
}
