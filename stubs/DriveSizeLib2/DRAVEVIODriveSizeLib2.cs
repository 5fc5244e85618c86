// Stand-in for the host's type library DRAVEVIODriveSizeLib2 (the interfaces through which the host
// and a plug-in component such as DRAVEVIO.MCSize.UI.AppInterface talk): only the members that the
// component implements or calls and that the host stand-in (stubs/Starter) calls.
namespace DRAVEVIODriveSizeLib2
{
	/// <summary>
	/// What a component asks of the host through IMainComponent.RegisterRequest.
	/// </summary>
	public enum dsRequestEnum
	{
		dsCLOSE,
		dsOPEN,
		dsREQUEST
	}

	/// <summary>
	/// The host's callback object, handed to the component with set_theMainComponent.
	/// </summary>
	public interface IMainComponent
	{
		void RegisterRequest(ref dsRequestEnum req, ref object param);

		void RegisterWindowPos(ref int top, ref int left, ref int height, ref int width);

		void RegisterNewRecent(ref string FName, ref string Path);
	}

	/// <summary>
	/// The component's interface as the host calls it.
	/// </summary>
	public interface _IAppInterface
	{
		void set_theMainComponent(ref IMainComponent value);

		void InitComponent();

		short NewProject(ref string ProjType);

		short OpenProject(ref string Path, ref string FName, ref string ProjType);
	}

	public interface IAppInterface : _IAppInterface
	{
	}

	/// <summary>
	/// The component's event source interface; no event is raised through it.
	/// </summary>
	public interface IAppInterfaceEvents
	{
	}
}
