/*
 * Three task states; InProgress is the default value 0.
 */
namespace TaskSystem
{
	public enum TaskResolution
	{
		InProgress,
		Completed,
		Failed
	}
}
