using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace DraneTro.Command
{
	// Token: 0x020002B3 RID: 691
	internal class ClassXml
	{
		// Token: 0x06001231 RID: 4657 RVA: 0x003334DC File Offset: 0x003316DC
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataSet DataSetLoadFormXml(object fullFileName)
		{
			DataSet dataSet = new DataSet();
			DataSet result;
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader xmlReader = XmlReader.Create((string)fullFileName, settings))
				{
					dataSet.ReadXml(xmlReader, XmlReadMode.ReadSchema);
				}
			}
			catch (SystemException)
			{
				result = null;
				return result;
			}
			result = dataSet;
			return result;
		}

		// Token: 0x06001232 RID: 4658 RVA: 0x00333534 File Offset: 0x00331734
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DataSetSaveToXml(object thisDataSet, object fullFileName)
		{
			if (thisDataSet == null)
			{
				return;
			}
			FileStream fileStream = new FileStream((string)fullFileName, FileMode.Create);
			XmlTextWriter xmlTextWriter = new XmlTextWriter(fileStream, Encoding.Unicode);
			((DataSet)thisDataSet).WriteXml(xmlTextWriter, XmlWriteMode.WriteSchema);
			xmlTextWriter.Close();
		}

		// Token: 0x06001233 RID: 4659 RVA: 0x00333590 File Offset: 0x00331790
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClassXml()
		{
		}
	}
}
