/*
 * Tags a region button with the region ID assigned to it.
 */
using UnityEngine;

public class BtnRegion : SubUIBase
{
    public int m_regionID;
}
