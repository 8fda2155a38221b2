/// <summary>Counts up the total revenue on the job-complete page.</summary>
public class TotalRevenueBonus : RewardCounter { }
