// Stand-in for the Master Audio plug-in (namespace DarkTonic.MasterAudio): plays nothing.
namespace DarkTonic.MasterAudio {
	public class MasterAudio {
		public static void PlaySound(string sType) {}
	}
}
