/// <summary>
/// Holds one draw request: plane, machine id, cost item and amount, repeat flag, related UIs and
/// reset count.
/// </summary>
public class DrawExpense
{
    public eDrawPlane eDrawType;
    public int DrawMachineId;
    public ItemData CostItem;
    public int DrawCost;
    public bool IsDrawAgain;
    public DrawMachineUI MachineSubUI;
    public DrawCard_New2UIView NewMachineUI;
    public UnknowBoxGetNewRole UnknowBox;
    public int ResetTimes;
}
