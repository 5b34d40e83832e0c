/*
 * Defines concrete gem filters, each reporting its own eFilterGem value. The color filters share
 * PickColor, which keeps gems whose Setting.color equals the id a subclass returns from GetColor.
 * The two group filters add only their filter type, and PickCanPromote passes the input through
 * unfiltered.
 */
using System.Collections.Generic;
using System.Linq;

public class PickTonedGroup : PickGroup
{
	#region implemented abstract members of PickGroup
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.TonedGroup;
	}
	#endregion
}

public class PickColorfulGroup : PickGroup
{
	#region implemented abstract members of PickGroup
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.ColorfulGroup;
	}
	#endregion
}

public abstract class PickColor : Pick
{


#region implemented abstract members of Pick

	/// <summary>
	/// Matching gems keep their input order, and an empty array gives an empty sequence.
	/// </summary>
	protected override IEnumerable<Gem> Implement_SortList (Gem[] iAry_NeedSortGems)
	{
		int _color = GetColor ();
		// Where is lazy, so the comparison runs only when the result is enumerated; _color is read
		// once beforehand, so GetColor is called once per sort.
		IEnumerable<Gem> _temp = iAry_NeedSortGems.Where (iGem => iGem.Setting.color == _color);
		return _temp;
	}
	#endregion

	/// <summary>
	/// Each subclass returns its own fixed id, and a gem matches only on exact equality with
	/// Setting.color.
	/// </summary>
	abstract protected int GetColor();
}

public class PickRedGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		// Each subclass pairs one id with one eFilterGem value; changing only one of them makes
		// the reported filter type and the kept gems disagree.
		return 401000001;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Red;
	}
	#endregion
}

public class PickBlueGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000003;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Blue;
	}
	#endregion
}

public class PickYellowGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000002;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Yellow;
	}
	#endregion
}

public class PickOrangeGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000004;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Orange;
	}
	#endregion
}

public class PickPurpleGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000006;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Purple;
	}
	#endregion
}

public class PickGreenGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000005;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Green;
	}
	#endregion
}

public class PickColorfulGem : PickColor
{
	#region implemented abstract members of PickColor
	protected override int GetColor () 
	{
		return 401000007;
	}
	#endregion
	#region implemented abstract members of Pick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Colorful;
	}
	#endregion
}

public class PickCanPromote: Pick
{
	protected override IEnumerable<Gem> Implement_SortList (Gem[] iAry_NeedSortGems)
	{
		// Every gem passes; the array itself is returned as the sequence.
		return iAry_NeedSortGems;
	}

	#region implemented abstract members of Pick

	public override eFilterGem GetFilterType()
	{
		return eFilterGem.Promote;
	}
	#endregion
}
