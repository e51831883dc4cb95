/*
 * Plays the movie named by param[0]: it fades to black over one second, stops music, starts the
 * movie coroutine and switches to the home BGM; after 0.1 s it fades back in and, when that fade
 * completes, returns the event manager to Command and finishes.
 */
using UnityEngine;
using System.Collections;

public class CommandViewMovie : EventCommand
{
	public static readonly string Id = typeof(CommandViewMovie).Name.Replace(Tag, string.Empty);

    private static string movie_name;

    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        movie_name = param[0];
		
		CommonFunc.FadeOut((string s) => {
			
			
			SoundManager.Instance.StopBGMImmediately();
			StartCoroutine(MovieController.OnPlayMovie(movie_name, Color.black, FullScreenMovieControlMode.Hidden));
			
			// Runs right after the movie coroutine starts, not when it ends.
			CommandEnd();
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			
		},null, 1.0f, true, Color.black, false);

    }


    public void CommandEnd()
    {
        StartCoroutine("Wait", 0.1f);

    }


    public IEnumerator Wait(float second = 0.0f)
    {

        yield return new WaitForSeconds(second);

        CommonFunc.FadeIn(OnfadeInComplete, null, 0.5f, true, default(Color), true);

    }


    public void OnfadeInComplete(string param = "")
    {
        eventManager.Status = EventManager.StatusType.Command;
		
		Finish();
    }

}
