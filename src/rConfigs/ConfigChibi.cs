/*
 * Classifies stored settings text as blank, parseable or malformed; text counts as parseable
 * exactly when constructing ConfigChibi from it throws nothing.
 */
using System;


namespace DraneTro.rConfigs;

internal class ConfigChibi
{

	public static bool TryParse(
		object jsonStr, 
		out ConfigChibi cwg)
	{
		try
		{
			cwg = new ConfigChibi((string)jsonStr);
			return true;
		}
		catch
		{
			cwg = null;
			return false;
		}
	}

	public static FormatState OkFormat(object jsonStr)
	{
		FormatState fileState;
		// Whitespace-only text is reported as blank and never parsed; a null or non-string
		// argument throws here.
		if (((string)jsonStr).Trim() == "")
		{
			fileState = FormatState.未知;
		}
		else if (TryParse(jsonStr, out _))
		{
			fileState = FormatState.正常;
		}
		else
		{
			fileState = FormatState.异常;
		}
		return fileState;
	}

	public ConfigChibi(string jsonStr)
	{

	}

	public ConfigChibi()
	{

	}

	public override string ToString()
	{
		return "7008";
	}

	public string ToJsonString()
	{
		return "";
	}
}
