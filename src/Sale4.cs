/*
 * The timed sale of SaleType.Underlight: every speaker boost also drops a box, bought as "saleunderlight".
 */
public class Sale4 : SaleOffer
{
    protected override string productId { get { return "saleunderlight"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.loa100 = true;
    }
}
