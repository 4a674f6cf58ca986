// Subtypes of resource goods (the goods table's subtype).
public enum ResourceSubType
{
    MonthCard = 1,  //月卡
}
