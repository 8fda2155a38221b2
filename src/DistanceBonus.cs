/// <summary>Counts up the distance bonus on the job-complete page.</summary>
public class DistanceBonus : RewardCounter { }
