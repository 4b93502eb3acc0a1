/*
 * Wraps the Java class named in CLASS_NAME for C# callers, either adopting an existing native
 * pointer or creating a new Java instance from an API client.
 */
namespace Com.Google.Android.Gms.Games
{
	public class Games_BaseGamesApiMethodImpl<R> : Google.Developers.JavaObjWrapper 
		where R: Com.Google.Android.Gms.Common.Api.Result
	{
		const string CLASS_NAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";

		public Games_BaseGamesApiMethodImpl(System.IntPtr ptr) : base(ptr) { }

		public Games_BaseGamesApiMethodImpl(Com.Google.Android.Gms.Common.Api.GoogleApiClient googleApiClient) {
			CreateInstance(CLASS_NAME, new object[] { googleApiClient });
		}

	}
}
