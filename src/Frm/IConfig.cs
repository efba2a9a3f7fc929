/*
 * Contract for the settings dialog of one automation kind: it is shown over an owner window with a
 * command string, and saves are announced through OnConfigSaved.
 */
using System.Windows.Forms;
using DraneTro.rObjects;
using DraneTro.rConfigs;

namespace DraneTro.Frm
{
    /// <summary>
    /// 配置保存时触发：操作类型、新的配置字符串、是否修改延迟、延迟秒数
    /// </summary>
    delegate void ConfigElpsed(AutoType at, string commandStr, bool isModifyDelay, int delayTime);

    interface IConfig
    {
        AutoType AT { get; }
        void ConfigShow(IWin32Window owner, string CommandStr);
        void ConfigClose();
        event ConfigElpsed OnConfigSaved;
    }
}
