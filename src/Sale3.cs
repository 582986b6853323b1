/*
 * The timed sale of SaleType.Fireplace: every pump and party light boost also drops a box, bought as "salefireplace".
 */
public class Sale3 : SaleOffer
{
    protected override string productId { get { return "salefireplace"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.SunRain100 = true;
    }
}
