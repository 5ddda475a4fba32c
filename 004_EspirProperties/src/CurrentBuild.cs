/*
 * Sets a fixed pair of build flags once: advisor build off, supplier build on.
 */
namespace Espir_Properties
{
	public static class CurrentBuild
	{
		static CurrentBuild()
		{
			IsAdvisorBuild = false;
			IsSupplierBuild = true;
		}

		public static bool IsAdvisorBuild { get; private set; }
		public static bool IsSupplierBuild { get; private set; }
	}
}
