/// <summary>Counts up the time bonus on the job-complete page.</summary>
public class TotalTImeBonus : RewardCounter { }
