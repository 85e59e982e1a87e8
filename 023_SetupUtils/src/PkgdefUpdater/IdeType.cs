/*
 * Supported SQL Server Management Studio and Visual Studio editions.
 */
namespace SetupUtils.PkgdefUpdater; 

enum IdeType {
	SSMS2012,
	SSMS2014,
	SSMS2016,
	SSMS2017,
	SSMS2018,
	SSMS19,
	SSMS20,
	SSMS21,
	SSMS22,

	VS2010,
	VS2012,
	VS2013,
	VS2015,
	VS2017,
	VS2019,
	VS2022,
	VS2026,
}
