/*
 * Sends native callbacks to the GameConfigs2015 object with the send command and checks the
 * results: rating, web view logs, a promo code that opens 15 levels and 5 cars, and the
 * AdFreeButton that each scene load hides and an ad event shows again. The referrer and email
 * requests go through HttpClient.DefaultProxy, which points first at a closed loopback port and
 * then at a local listener that prints the requests it receives.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class NativeTests
{
	[Fact]
	public void NativeCallbacksRateUnlockLogAndShowTheAdFreeButtonThatEachLoadHides()
	{
		Play.Start();
		Play.Do("wait 1.1");
		Assert.True(Play.Active("AdFreeButton"));
		Play.Do("send GameConfigs2015 OnRateClicked yes", "send GameConfigs2015 onWebViewShow true", "send GameConfigs2015 onWebViewHide",
			"send GameConfigs2015 OnNoAdsMessageOkay ok", "send GameConfigs2015 onPromoCode yes");
		Assert.Equal("true", PlayerPrefs.GetString("rated"));
		Assert.Contains("Applog On WebView is Showing NormalMG=True", Play.Output);
		Assert.Contains("Applog On WebView Hide", Play.Output);
		Assert.Contains("Applog OnNoAdsMessageOkay", Play.Output);
		Assert.Contains("toast: Successfully Added PromoCode..!", Play.Output);
		Assert.Equal(15, PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		Assert.Equal(5, PlayerPrefs.GetInt(GlobalVariables.g_sEnabledCarCount));

		Play.Do("wait 1.5", "tap PlayButton", "wait 1.1");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		Assert.False(Play.Active("AdFreeButton"));
		Play.Do("send GameConfigs2015 onOthersPageAdEvent");
		Assert.True(Play.Active("AdFreeButton"));
	}

	[Fact]
	public void ReferrerIsRetriedAfterAFailureAndMarkedSentOnceTheServerTakesIt()
	{
		Play.Start();
		// Nothing answers on this proxy, so the referrer send logs an error.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		Play.Do("send GameConfigs2015 myreferrer abc_def", "wait 0.1");
		Assert.Contains("applog Error at referrer to server..", Play.Output);
		// After the failure, sentref still holds the raw referrer, so the next send retries it.
		Assert.Equal("abc_def", PlayerPrefs.GetString("sentref"));

		// Port 0 lets the OS pick a free port, which is then read back for the proxy.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(() => Server.Serve(listener));
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Play.Do("send GameConfigs2015 myreferrer x", "wait 0.1");
		// The new referrer x is ignored: the stored abc_def is sent instead, split at the
		// underscore into download_from abc and d_type def.
		Assert.Contains("server got GET /gamedownload/download.php?download_from=abc&download_to=com.example.carparking&d_type=def", Play.Output);
		Assert.Equal("yes", PlayerPrefs.GetString("sentref"));

		Play.Do("send GameConfigs2015 OnEmail player@mail.example", "wait 0.1");
		// The email is URL-encoded, so @ becomes %40.
		Assert.Contains("server got GET /apps/store_emailid.php?emailid=player%40mail.example&gameno=1", Play.Output);
		Assert.Contains("applog stored email to server..", Play.Output);
	}
}
