// Stand-in for Android's resource system (Mono.Android): ids are read from the app's generated
// Resource class and files from its Resources and Assets folders beside the app's assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

using Android.Util;

[assembly: InternalsVisibleTo("Launcher")]

namespace Android
{
	/// <summary>
	/// The platform's own resources that the app names; the values are Android's.
	/// </summary>
	public sealed class Resource
	{
		public sealed class Color
		{
			public const int Transparent = 17170445;
		}

		public sealed class Drawable
		{
			public const int ArrowUpFloat = 17301505;
		}
	}
}

namespace Android.Runtime
{
	/// <summary>
	/// Names the Java class that a bound type stands for, so layouts can name it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public static class ResourceIdManager
	{
		/// <summary>
		/// Makes the next look-up read the app's Resource class again.
		/// </summary>
		public static void UpdateIdValues()
		{
			AppResources.Designer = null;
		}
	}

	internal static class AppResources
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		private static Assembly app;

		internal static Type Designer { get; set; }

		/// <summary>
		/// The app's assembly, known from its first activity.
		/// </summary>
		internal static Assembly App
		{
			get { return app; }
			set
			{
				app = value;
				Designer = null;
			}
		}

		internal static string Folder
		{
			get { return Path.GetDirectoryName(App.Location); }
		}

		private static IEnumerable<Type> Tables(string kind)
		{
			Designer = Designer ?? App.GetTypes().First(type => type.Name == "Resource" && type.GetNestedType("Id") != null);
			return new[] { Designer.GetNestedType(kind), typeof(Resource).GetNestedType(kind) }.Where(type => type != null);
		}

		/// <summary>
		/// The name of a resource id, or null when no table holds it.
		/// </summary>
		internal static string TryName(string kind, int id)
		{
			return Tables(kind).SelectMany(type => type.GetFields())
				.Where(field => field.IsLiteral && (int)field.GetRawConstantValue() == id)
				.Select(field => field.Name).FirstOrDefault();
		}

		internal static string Name(string kind, int id)
		{
			return TryName(kind, id) ?? throw new Content.Res.Resources.NotFoundException(string.Format("Resource ID #0x{0:x}", id));
		}

		/// <summary>
		/// The id of a reference such as "@+id/Colors" or "@drawable/eye_open".
		/// </summary>
		internal static int Id(string kind, string reference)
		{
			string name = reference.Substring(reference.IndexOf('/') + 1);
			FieldInfo field = Tables(kind).Select(type => type.GetField(name)).FirstOrDefault(found => found != null);
			return field != null ? (int)field.GetRawConstantValue() : throw new Content.Res.Resources.NotFoundException(reference);
		}

		/// <summary>
		/// The name of a drawable (or colour) whose file the app ships or the platform holds.
		/// </summary>
		internal static string Drawable(int id)
		{
			string name = TryName("Color", id);
			if (name != null)
			{
				return name;
			}

			name = Name("Drawable", id);
			bool platform = typeof(Resource.Drawable).GetField(name) != null;
			if (!platform && !Directory.EnumerateFiles(Path.Combine(Folder, "Resources", "drawable"), name + ".*").Any())
			{
				throw new Content.Res.Resources.NotFoundException("File res/drawable/" + name + " from drawable resource ID #0x" + id.ToString("x"));
			}

			return name;
		}

		internal static XDocument Xml(string folder, int id)
		{
			string kind = char.ToUpper(folder[0]) + folder.Substring(1);
			string file = Path.Combine(Folder, "Resources", folder, Name(kind, id) + ".xml");
			if (!File.Exists(file))
			{
				throw new Content.Res.Resources.NotFoundException("File res/" + folder + "/" + Path.GetFileName(file) + " from resource ID #0x" + id.ToString("x"));
			}

			return XDocument.Load(file);
		}

		/// <summary>
		/// A literal, or the text of an "@string/Name" reference from Resources/values.
		/// </summary>
		internal static string Text(string value)
		{
			if (value == null || !value.StartsWith("@string/"))
			{
				return value;
			}

			string name = value.Substring("@string/".Length);
			return Directory.EnumerateFiles(Path.Combine(Folder, "Resources", "values"), "*.xml")
				.SelectMany(file => XDocument.Load(file).Root.Elements("string"))
				.Where(element => (string)element.Attribute("name") == name)
				.Select(element => element.Value).FirstOrDefault() ?? throw new Content.Res.Resources.NotFoundException(value);
		}

		/// <summary>
		/// A view class named as in a layout: a bare name is an Android widget, a dotted name the
		/// class that a bound type registers, or an android.* class by its last part.
		/// </summary>
		internal static Type ViewType(string name)
		{
			if (name.StartsWith("android."))
			{
				name = name.Substring(name.LastIndexOf('.') + 1);
			}

			if (!name.Contains('.'))
			{
				Type widget = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
					.Select(space => typeof(AppResources).Assembly.GetType(space + name)).FirstOrDefault(type => type != null);
				return widget ?? throw new Views.InflateException("Error inflating class " + name);
			}

			string registered = name.Replace('.', '/');
			return new[] { App }.Concat(App.GetReferencedAssemblies().Select(Assembly.Load))
				.SelectMany(assembly => assembly.GetTypes())
				.FirstOrDefault(type => type.GetCustomAttribute<RegisterAttribute>()?.Name == registered)
				?? throw new Views.InflateException("Error inflating class " + name);
		}
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		private static readonly Resources system = new Resources();

		public static Resources System
		{
			get { return system; }
		}

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}

	public class AssetManager
	{
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(Runtime.AppResources.Folder, "Assets", fileName));
		}
	}
}

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}

	/// <summary>
	/// A medium-density screen, where one dip is one pixel.
	/// </summary>
	public class DisplayMetrics
	{
		public float Density { get; set; } = 1f;

		public float ScaledDensity { get; set; } = 1f;
	}

	public static class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip:
					return value * metrics.Density;
				case ComplexUnitType.Sp:
					return value * metrics.ScaledDensity;
				default:
					return value;
			}
		}
	}
}
