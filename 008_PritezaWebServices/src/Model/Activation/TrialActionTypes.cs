/*
 * Enumerates trial actions, with None as 0 and the others spaced by ten.
 */
namespace Priteza.Web.Services.Model.Activation 
{
	public enum TrialActionTypes
	{
        None= 0,
        ChangeTrialCodeToStandard = 10,
        ChangeTrialCode = 20,
        Error = 30
	}
}
