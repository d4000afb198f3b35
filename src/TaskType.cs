/// <summary>
/// Mission task kinds; Mission saves each one's progress under "mission" followed by the name.
/// </summary>
public enum TaskType
{
    FindFemale,
    GetChildToAGroup
}
