/*
 * Gives the shared Facebook loader its iOS implementation by getting the IOSFacebook component
 * from the factory, which adds one when none exists.
 */
using UnityEngine;
using FB;

namespace Facebook
{
	public class IOSFacebookLoader : CompiledFacebookLoader
	{
		public IOSFacebookLoader()
		{
		}

		override protected IFacebook fb
		{
			get
			{
				return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
			}
		}
	}
}
