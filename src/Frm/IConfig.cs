/*
 * Contract for the settings dialog of one automation kind: it is shown over an owner window with a
 * command string, and saves are announced through OnConfigSaved.
 */
using System.Windows.Forms;
using DraneTro.rObjects;
using DraneTro.rConfigs;

namespace DraneTro.Frm
{
    interface IConfig
    {
        AutoType AT { get; }
        void ConfigShow(IWin32Window owner, string CommandStr);
        void ConfigClose();
        event ConfigElpsed OnConfigSaved;
    }
}
