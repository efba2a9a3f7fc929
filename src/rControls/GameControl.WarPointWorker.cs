/*
 * Runs one worker task on its own thread. It checks membership and stops the task if that fails.
 * Otherwise it announces and starts the task, then polls for a private command after each wait
 * until the wait signals a stop.
 */
using FluorineFx;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.rConfigs;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void warPointWorker(object state)
        {
            // state must be a MyAutoThread, or myat is null and the next line throws.
            GameControl.MyAutoThread myat = state as GameControl.MyAutoThread;

            if (!threadCheckVIP(myat.AT))
            {
                this.gameThreadStop(myat.AT);
                return;
            }

            threadShow(DraneTro.Command.MessageType.Common, myat.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(54102));
            this.gameThreadStart(myat.AT);

            // A true result from DelayWaitSecend ends the loop.
            while (!this.DelayWaitSecend(myat))
            {
                try
                {
                    string threadPrivateCommand = this.getThreadPrivateCommand(myat);
                    if (threadPrivateCommand != "")
                    {
                        ConfigWarPoint v;
                        ConfigWarPoint.TryParse(threadPrivateCommand, out v);
                    }
                }
                catch (Exception eag)
                {
                    // Exceptions never leave the loop, so polling continues; they are only shown
                    // when BasePub.isTest is set.
                    if (BasePub.isTest)
                    {
                        threadShow(DraneTro.Command.MessageType.Error, myat.ToString() + eag.Message);
                    }
                }
            }
        }
    }
}
