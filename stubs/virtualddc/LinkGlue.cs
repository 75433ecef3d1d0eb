// Stand-in for the controller device: compile glue for the linked editor sources.
// SystemRegister's program-image request builders name DDC_Const.DDC_Comm_Buffer_Nb. The
// stand-in builds no requests (it stores whatever blocks arrive), so that constant is never
// used here; this internal copy only lets the linked file compile without the editor.
namespace BralaNex.DDC
{
	internal static class DDC_Const
	{
		internal const int DDC_Comm_Buffer_Nb = 128;
	}
}
