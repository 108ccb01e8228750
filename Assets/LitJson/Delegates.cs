/*
 * Delegate types for custom import, export, object factories and wrapper creation, mostly paired
 * as public generic and internal object-typed forms.
 */
namespace LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
	internal delegate object ImporterFunc(object input);
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	internal delegate void ExporterFunc(object obj, JsonWriter writer);
	public delegate T FactoryFunc<T>();
	internal delegate object FactoryFunc();
	public delegate IJsonWrapper WrapperFactory();
}
