/*
 * Marks a field whose parsed text the settings parsers pass through
 * LanguageModule.ConvertToTargetLanguage.
 */
using System;

public class LanguageCheckAttribute : Attribute
{
	public enum LanguageType
        {
            _language,
        }
	
	public LanguageCheckAttribute (LanguageType language)
    {
       this.language = language;
    }
    
    public LanguageType language;
}
