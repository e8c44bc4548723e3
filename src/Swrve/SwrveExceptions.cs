/*
 * Classifies a web request's outcome and whether a response body is expected.
 */
namespace Swrve
{
	public enum WwwDeducedError
	{
		NoError,
		NetworkError,
		ApplicationErrorHeader,
		ApplicationErrorBody
	}
	public enum WwwExpectedResponse
	{
		BodyExpected,
		NoBodyExpected
	}
}
