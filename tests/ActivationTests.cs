using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using UnityEngine;
using Xunit;

public class ActivationTests
{
	static readonly string[] Labels = { "LabelChecker", "LabelLimit", "LabelSuccess", "LabelInternet", "LabelSerialError" };

	/// <summary>
	/// Joins the active labels in the order of Labels; none active gives "".
	/// </summary>
	static string Shown() { return string.Join(" ", Labels.Where(App.Active)); }

	[Fact]
	public void RefusedScanShowsSerialErrorAndStaysUnactivated()
	{
		Vendor.Start();
		App.StartAtMain();
		App.Do("tap GUIManager playButtonClicked", "tap ScannerManager LauchScanner");
		Assert.False(App.Active("ScannerAutoPanel"));
		App.Do("scan ABCD-1234", "wait 2");
		Assert.Equal("LabelSerialError", Shown());
		Assert.Equal("", PlayerPrefs.GetString("Status"));
	}

	[Fact]
	public async Task RefusedTypedCodePostsId6AndTripleMd5()
	{
		IFormCollection posted = null;
		// Port 0 lets the system choose a free port; server.Urls.First() gives the one actually
		// bound.
		WebApplication server = VendorServer.Build(new[] { "--urls", "http://127.0.0.1:0" }, Vendor.PacksDir);
		server.Use(async (context, next) => {
			// Keeps the form of any POST, then passes the request on to the vendor routes.
			if (context.Request.Method == "POST") posted = await context.Request.ReadFormAsync();
			await next();
		});
		await server.StartAsync();
		try {
			Vendor.Proxy(server.Urls.First());
			App.StartAtMain();
			App.Do("tap GUIManager playButtonClicked", "tap GUIManager showCustomScannerPanel", "type CustomCode ABCD-1234", "tap ScannerManager getManualCode", "wait 2");
			Assert.Equal("6", posted["id"]);
			// The posted hash must equal this fixed value for the typed code.
			Assert.Equal("9b0e9e8ed1006cf167d7f50d15e80999", posted["hash"]);
			Assert.Equal("LabelSerialError", Shown());
			Assert.Equal("", PlayerPrefs.GetString("Status"));
		} finally {
			await server.StopAsync();
			// Puts back the usual vendor for the tests that follow.
			Vendor.Start();
		}
	}

	[Fact]
	public void NoConnectionShowsInternetLabel()
	{
		// Pointing the app at local port 1 makes the request fail to connect.
		Vendor.Proxy("http://127.0.0.1:1");
		App.StartAtMain();
		App.Do("tap GUIManager playButtonClicked", "tap ScannerManager LauchScanner", "scan ABCD-1234", "wait 1");
		Assert.Equal("LabelInternet", Shown());
		Assert.Equal("", PlayerPrefs.GetString("Status"));
	}

	[Fact]
	public void ClosingTheScannerReturnsToScannerPanel()
	{
		App.StartAtMain();
		App.Do("tap GUIManager playButtonClicked", "tap ScannerManager LauchScanner", "scan close");
		Assert.True(App.Active("ScannerAutoPanel"));
		Assert.False(App.Active("ErrorMessageBox"));
	}

	[Fact]
	public void LimitAnswerShowsLimitLabel()
	{
		App.StartAtMain();
		App.Do("tap GUIManager playButtonClicked", "tap ScannerManager LauchScanner");
		// Feeds the answer "0" straight in to check the label it maps to.
		App.Get<GUIManager>("GUIManager").showErrorMessageBox("0");
		Assert.Equal("LabelLimit", Shown());
	}
}
