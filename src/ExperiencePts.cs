/// <summary>Counts up the mission's XP on the job-complete page.</summary>
public class ExperiencePts : RewardCounter { }
