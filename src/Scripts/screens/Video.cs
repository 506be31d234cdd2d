/*
 * Plays a movie while loading the launch screen in the background, holding scene activation until
 * the movie stops playing.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
    public class Video : MonoBehaviour
    {
        public MovieTexture movie;
        private bool _init;
        private AsyncOperation async;

        IEnumerator Start()
        {
            _init = true;
            movie.Play();
            async = Application.LoadLevelAsync(SceneNames.LAUNCH_SCREEN);
            // While activation is held, the awaited load does not complete, so the log runs only
            // after Update releases it.
            async.allowSceneActivation = false;
            yield return async;
            Debug.Log("Loading complete");
        }

        void Update()
        {
            // Clearing _init makes the release happen only once.
            if (!movie.isPlaying && _init)
            {
                _init = false;
                async.allowSceneActivation = true;
            }
        }
    }
}
