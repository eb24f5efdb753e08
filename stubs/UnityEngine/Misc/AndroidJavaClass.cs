// Stand-in for UnityEngine.AndroidJavaClass: there is no Android here, so calls do nothing.
namespace UnityEngine
{
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }

		public void CallStatic(string methodName, params object[] args) { }
	}
}
