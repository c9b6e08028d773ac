/*
 * Holds one program word as two strings; NCWord joins address and value with nothing between, so
 * "X" and "10.5" give "X10.5".
 */
namespace SELRADOR.MachinePostProc
{
    public class CNCWord
    {
        private string address;
        private string value;

        public string Address
        {
            get => address;
            set => address = value;
        }

        public string Value
        {
            get => value;
            set => this.value = value;
        }

        public string NCWord => address + value;
    }
}
