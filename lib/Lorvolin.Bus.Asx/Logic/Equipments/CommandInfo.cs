using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// The answer to a command asked of an equipment or of the permission control: whether it may be carried out,
    /// and the object that carries it out.
    /// </summary>
    public class CommandInfo
    {
        /// <summary>Creates a refused command.</summary>
        public CommandInfo()
        {
            this.CommandStatus = CommandStatus.Failure;
        }

        /// <summary>Whether the command may be carried out.</summary>
        public CommandStatus CommandStatus { get; set; }

        /// <summary>The object that carries it out (e.g. an IFtpDownload), or null.</summary>
        public object Command { get; set; }
    }
}
