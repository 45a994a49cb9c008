namespace Draberix.Cmt
{
    // The Ethernet terminals named by CMT_OBJ talk over TCP as the JAIA driver does.
    public class CMT_COLLETER_ETH : CMT_JAIA
    {
        public CMT_COLLETER_ETH(ref enmStatusTerminal status) : base(ref status) { }
    }

    public class CMT_GERTEC_ETH : CMT_JAIA
    {
        public CMT_GERTEC_ETH(ref enmStatusTerminal status) : base(ref status) { }
    }
}
