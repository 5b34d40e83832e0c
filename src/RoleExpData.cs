/*
 * Turns delimited settings text into an array of RoleExpData rows. The first line is a header;
 * each later line becomes one object whose columns are parsed by position. Parse failures and
 * extra columns are logged instead of thrown, so a bad cell leaves that field at 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoleExpData {
    public int LV;
    public int expSum;

    public static RoleExpData[] InstantiateObjBySwitchCaseEnumAll ( string iAllDataText)
    {
        List<RoleExpData> objList = new List<RoleExpData>();

        string[] _tokensByLines = SettingsTextParser.ParseToLines (iAllDataText).ToArray();

        string[] _namesOfFields = _tokensByLines [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());

        System.Reflection.FieldInfo[] _fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(RoleExpData), _tokensByLines [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ()));

        // Starting at 1 skips the header, so text with only a header yields an empty array.
        for (int i = 1; i < _tokensByLines.Length; ++i) 
        {
            RoleExpData _obj = new RoleExpData();
            RoleExpData.SetField (ref _obj, _namesOfFields, _fieldInfos, _tokensByLines [i]);
            objList.Add (_obj);
        }
        return objList.ToArray ();
    }


    static void SetField( ref RoleExpData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) 
    {
        string[] _tokensOfFields = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
        // Only the tokens present are visited, so a row with one column leaves expSum at 0.
        for (int i = 0; i < _tokensOfFields.Length; ++i) 
        {
            // Columns map by index alone: 0 to LV, 1 to expSum.
            switch ( i ) {
                case 0:


                    try {
                        ref_obj.LV =  Int32.Parse (_tokensOfFields [i]);
                    }
                    catch (Exception ex) {
                        Debug.LogErrorFormat ("excel：RoleExpData , field：LV , value = {0} , Error：{1}", _tokensOfFields [i].ToString (), ex.ToString ());            
                    }
                    break;


                case 1:


                    try {
                        ref_obj.expSum =  Int32.Parse (_tokensOfFields [i]);
                    }
                    catch (Exception ex) {
                        Debug.LogErrorFormat ("excel：RoleExpData , field：expSum , value = {0} , Error：{1}", _tokensOfFields [i].ToString (), ex.ToString ());            
                    }
                    break;

                // Each column past the second logs one error. For example, row "3,120,x" sets LV 3
                // and expSum 120, then logs once.
                default:
                    Debug.LogError ("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
