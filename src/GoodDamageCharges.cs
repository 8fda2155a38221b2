/// <summary>Counts up the goods-damage charge on the job-complete page.</summary>
public class GoodDamageCharges : RewardCounter { }
