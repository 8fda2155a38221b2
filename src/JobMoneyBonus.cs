/// <summary>Counts up the job's pay on the job-complete page.</summary>
public class JobMoneyBonus : RewardCounter { }
