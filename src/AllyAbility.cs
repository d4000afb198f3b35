/// <summary>
/// Marks its animal as an ally and records the leading animal.
/// </summary>
public class AllyAbility : Ability
{
    public bool isAlly;
    public Animal leader;

    public void SetAlly(Animal leader)
    {
        isAlly = true;
        this.leader = leader;
    }
}
