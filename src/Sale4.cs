/*
 * The timed sale of SaleType.Underlight: the speaker at x4 for good, bought as "saleunderlight".
 */
public class Sale4 : SaleOffer
{
    protected override string productId { get { return "saleunderlight"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.loa100 = true;
        GameManager.Instance.dataConfig.scaleLoa = 4;
    }
}
