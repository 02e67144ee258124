#pragma warning disable 1591

namespace OneApi {
	public partial class Resource {
		public partial class Id {

			public const int Home_Activity_Home_View = 0x7f080000;
			public const int Home_View_Link = 0x7f080001;
			public const int Home_View_Method = 0x7f080002;
			public const int Home_View_Menu = 0x7f080003;
			public const int Home_View_Menu_View = 0x7f080004;
			public const int linearLayout1 = 0x7f080005;
			public const int layoutPing = 0x7f080006;
			public const int layoutPost = 0x7f080007;
			public const int layoutGet = 0x7f080008;
			public const int layoutPut = 0x7f080009;
			public const int layoutDelete = 0x7f08000a;
			public const int layoutData = 0x7f08000b;
			public const int layoutPrivacy = 0x7f08000c;
			public const int layoutDeveloped = 0x7f08000d;
			public const int layoutRate = 0x7f08000e;
			public const int Data_View_Save = 0x7f08000f;
			public const int Data_View_List = 0x7f080010;

			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Id () {}
		}

		public partial class Layout {

			public const int activity_home = 0x7f0b0000;
			public const int activity_data = 0x7f0b0001;

			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Layout () {}
		}

		public partial class Style {

			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Style () {}
		}
	}
}
#pragma warning restore 1591
