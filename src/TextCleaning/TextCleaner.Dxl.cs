using System.Collections.Generic;
using DXLtoPSTConverter;

namespace TextCleaning
{
	// The DXL reader under the names ExportToOffice365 and ExportOption call it by; one
	// implementation, in DxlReader.
	internal partial class TextCleaner
	{
		public dxlfiledataobject LoadDXLDataObject(string path)
		{
			return DxlReader.GetdxlFileData(path);
		}

		public string GetSingleText(DxlData data, string name)
		{
			return DxlReader.Getdata(data, name);
		}

		public List<messageBody> GetFormulaText(DxlData data, string name)
		{
			return DxlReader.GOIDg6idLZ(data, name);
		}

		public List<messageBody> GOIDg6idLZ(DxlData data, string name)
		{
			return DxlReader.GOIDg6idLZ(data, name);
		}
	}
}
