/*
 * A second command object, for jobs that send over a connection of their own (startCulture); it
 * builds and sends exactly as Command does.
 */
namespace DraneTro.Command
{
    class Command1 : Command
    {
        public Command1(DraneTro.rControls.GameControl gc, string gateway, string destination) : base(gc, gateway, destination)
        {
        }
    }
}
