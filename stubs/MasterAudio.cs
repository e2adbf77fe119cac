// A plain stand-in for Master Audio (audio middleware), not the package itself: it plays nothing and
// writes the sound's name on a line of the console.
namespace DarkTonic.MasterAudio {
	public class MasterAudio {
		public static void PlaySound(string soundName) {
			System.Console.WriteLine(soundName);
		}
	}
}
