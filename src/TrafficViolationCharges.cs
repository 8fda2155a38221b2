/// <summary>Counts up the traffic-violation charge on the job-complete page.</summary>
public class TrafficViolationCharges : RewardCounter { }
