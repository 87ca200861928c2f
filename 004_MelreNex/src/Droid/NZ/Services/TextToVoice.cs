using Android.Content;
using Android.Speech.Tts;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Speaks sentences to the driver. The listener hears when the engine is ready; SayThis cuts
    /// off what is being said, SayThisOnceFinished waits its turn. Close releases the engine.
    /// </summary>
    public class TextToVoice : ITextToSpeechAndroidService
    {
        private TextToSpeech _textToSpeech;

        public TextToVoice(Context context, TextToSpeech.IOnInitListener listener)
        {
            _textToSpeech = new TextToSpeech(context, listener);
        }

        public void SayThis(string sentence)
        {
            _textToSpeech?.Speak(sentence, QueueMode.Flush, null, null);
        }

        public void SayThisOnceFinished(string sentence)
        {
            _textToSpeech?.Speak(sentence, QueueMode.Add, null, null);
        }

        public void Close()
        {
            if (_textToSpeech == null)
                return;
            _textToSpeech.Stop();
            _textToSpeech.Shutdown();
            _textToSpeech = null;
        }
    }
}
