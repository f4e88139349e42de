/*
 * Declares a result carrying a Status, and a callback that receives it.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}

	public interface ResultCallback<R> where R : Result
	{

		void onResult(R arg_Result_1);
	}
}
