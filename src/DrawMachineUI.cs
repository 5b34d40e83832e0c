/*
 * Base class for draw-machine sub-panels: a panel gets its DrawMachine through SetDrawMachine and
 * reads it back with GetDrawMachine, and subclasses report their layout kind and react to draw
 * results and to returning to the main UI. The static helpers package one draw plan into a
 * DrawExpense. They take the machine id, cost item and cost from the machine for a single or N
 * draw, and record which kind of panel issued it.
 */
using UnityEngine;

public abstract class DrawMachineUI : SubUIBase
{
    /// <summary>
    /// Set only by SetDrawMachine and stays null until that call.
    /// </summary>
    DrawMachine m_drawMachine;

    public abstract bool IsGenericLayout();

    public void SetDrawMachine( DrawMachine iDrawMachine )
    {
        m_drawMachine = iDrawMachine;
    }

    protected DrawMachine GetDrawMachine()
    {
        return m_drawMachine;
    }

    public abstract void OnDrawResEvent();

    public abstract void OnReturnToMainUI();

    #region static method

    /// <summary>
    /// Each factory puts the calling panel in exactly one of MachineSubUI or NewMachineUI, leaves
    /// the other null, and starts ResetTimes at 0.
    /// </summary>
    public static DrawExpense Create_OnceDrawExpense( DrawMachine iDrawMachine, DrawMachineUI iMachineUI )
    {
        DrawExpense result = new DrawExpense() 
        { 
            eDrawType = eDrawPlane.SingleDraw, 
            DrawMachineId = iDrawMachine.MachineID, 
            CostItem = iDrawMachine.GetCostItem_OnceDraw(), 
            DrawCost = iDrawMachine.GetCost_OnceDraw(), 
            MachineSubUI = iMachineUI,
            NewMachineUI = null,
            ResetTimes = 0 };
        return result;
    }

    public static DrawExpense Create_OnceDrawExpense(DrawMachine iDrawMachine, DrawCard_New2UIView iMachineUI)
    {
        // With no machine, the expense still records the plan type and panel, but uses -1 for
        // DrawMachineId and DrawCost and a null CostItem in place of machine data.
        if (iDrawMachine == null)
        {

            DrawExpense r = new DrawExpense()
            {
                eDrawType = eDrawPlane.SingleDraw,
                DrawMachineId = -1,
                CostItem = null,
                DrawCost = -1,
                MachineSubUI = null,
                NewMachineUI = iMachineUI,
                ResetTimes = 0
            };
            return r;
        }

        DrawExpense result = new DrawExpense()
        {
            eDrawType = eDrawPlane.SingleDraw,
            DrawMachineId = iDrawMachine.MachineID,
            CostItem = iDrawMachine.GetCostItem_OnceDraw(),
            DrawCost = iDrawMachine.GetCost_OnceDraw(),
            MachineSubUI = null,
            NewMachineUI = iMachineUI,
            ResetTimes = 0
        };
        return result;
    }

    /// <summary>
    /// Works like the single-draw factory but reads the N-draw cost item and cost; a null machine
    /// yields the same -1 and null values.
    /// </summary>
    public static DrawExpense Create_N_DrawExpense( DrawMachine iDrawMachine, DrawMachineUI iMachineUI )
    {
        if (iDrawMachine == null)
        {

            DrawExpense r = new DrawExpense()
            {
                eDrawType = eDrawPlane.N_Draw,
                DrawMachineId = -1,
                CostItem = null,
                DrawCost = -1,
                MachineSubUI = iMachineUI,
                NewMachineUI = null,
                ResetTimes = 0
            };
            return r;
        }

        DrawExpense result = new DrawExpense()
        {
            eDrawType = eDrawPlane.N_Draw,
            DrawMachineId = iDrawMachine.MachineID,
            CostItem = iDrawMachine.GetCostItem_N_Draw(),
            DrawCost = iDrawMachine.GetCost_N_Draw(),
            MachineSubUI = iMachineUI,
            NewMachineUI = null,
            ResetTimes = 0
        };
        return result;
    }

    public static DrawExpense Create_N_DrawExpense(DrawMachine iDrawMachine, DrawCard_New2UIView iMachineUI)
    {
        DrawExpense result = new DrawExpense()
        {
            eDrawType = eDrawPlane.N_Draw,
            DrawMachineId = iDrawMachine.MachineID,
            CostItem = iDrawMachine.GetCostItem_N_Draw(),
            DrawCost = iDrawMachine.GetCost_N_Draw(),
            MachineSubUI = null,
            NewMachineUI = iMachineUI,
            ResetTimes = 0
        };
        return result;
    }

    /// <summary>
    /// Builds a new DrawExpense with all seven fields assigned from the source, so reassigning a
    /// field on the clone leaves the source unchanged; MachineSubUI still refers to the same panel
    /// object.
    /// </summary>
    public static DrawExpense ToClone( DrawExpense iDrawExpense )
    {
        DrawExpense result = new DrawExpense()
        {
            eDrawType = iDrawExpense.eDrawType,
            DrawMachineId = iDrawExpense.DrawMachineId,
            CostItem = iDrawExpense.CostItem,
            DrawCost = iDrawExpense.DrawCost,
            MachineSubUI = iDrawExpense.MachineSubUI,
            NewMachineUI = iDrawExpense.NewMachineUI,
            ResetTimes = iDrawExpense.ResetTimes
        };
        return result;
    }
    #endregion
}
