/*
 * The timed sale of SaleType.Fireplace: the pump and the party light at x4 for good, bought as "salefireplace".
 */
public class Sale3 : SaleOffer
{
    protected override string productId { get { return "salefireplace"; } }
    protected override double dollar { get { return 3; } }

    protected override void Grant()
    {
        GameManager.Instance.dataConfig.SunRain100 = true;
        GameManager.Instance.dataConfig.scaleCloud = 4;
        GameManager.Instance.dataConfig.scaleSun = 4;
    }
}
