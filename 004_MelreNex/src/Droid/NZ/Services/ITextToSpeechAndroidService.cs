/*
 * Contract with one method that takes a sentence to speak.
 */
namespace MelreNex.Droid.NZ.Services
{
	public interface ITextToSpeechAndroidService
    {
        void SayThis(string sentence);
    }
}
