/*
 * Abstract base for bag items; RevertState clears both selection flags together.
 */
using Debug = UnityEngine.Debug;
public abstract class BagGoods {
    protected BagGoods() {

    }

    public bool beSelected {
        get;
        set;
    }

    public bool IsChosen { get; set; }

    public virtual void RevertState() {
        beSelected = false;
        IsChosen = false;
    }
}
