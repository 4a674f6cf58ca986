// The occasion a team is chosen for (MutualFormation.type): a copy turn uses team 1.
public enum Fight_Occasion
{
    trun = 1,
}
