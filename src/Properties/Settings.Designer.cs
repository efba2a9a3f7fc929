using Abv9LVGLme6DnuTi2C;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;
namespace DraneTro.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance;
		public static Settings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Settings.defaultInstance;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Settings()
		{
			QG1JNMDDCVMQeEY2Tq.ceq();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Settings()
		{
			QG1JNMDDCVMQeEY2Tq.ceq();
			Settings.defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
		}
	}
}
