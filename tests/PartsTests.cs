/*
 * Checks small parts of the game on their own: analytics output captured from the console, the
 * farm button's hit test, the text fitter, the canvas panel, the shuffles and the repeating timer.
 * Analytics tests route Console through Output and search the text for event names and values. The
 * UI tests build bare GameObjects and call the component methods directly instead of waiting for
 * frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PartsTests : SceneTest
{
    [Fact]
    public void OnceEventIsSentOnce()
    {
        // Output swaps Console.Out for a buffer, so the two reports can be counted as lines.
        string output = Output(() =>
        {
            AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.APP_FIRST_START);
            AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.APP_FIRST_START);
        });
        Assert.Single(output.Split('\n'), line => line.Contains("AppFirstStart"));
    }

    [Fact]
    public void RevenueSendsTheProductsIdPriceAndCurrency()
    {
        Product product = new Product
        {
            definition = new ProductDefinition { id = "stars_pack" },
            metadata = new ProductMetadata { localizedPrice = 2.99m, isoCurrencyCode = "EUR" }
        };
        // The revenue line carries id, price and currency in this exact order and format.
        string output = Output(() => AppsFlyerAnalytics.ReportRevenue(product));
        Assert.Contains("af_purchase {af_content_id=stars_pack, af_revenue=2.99, af_currency=EUR}", output);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture uses a comma as the decimal separator, so finding 2.99 here shows the
        // price is written without regard to the current culture; the finally block restores the
        // culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Contains("af_revenue=2.99,", Output(() => AppsFlyerAnalytics.ReportRevenue(product)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FlatButtonCallsBackOnATouchInsideOnly()
    {
        scene.manager.PushState<MetaGameState>();
        int calls = 0;
        scene.farm.buttonUpgrade.SetHandler(() => calls++);

        // OnMouseDown reports whether the point hit the button, and this button calls its handler
        // on the press itself, unlike the popup close button, which waits for the release.
        Assert.False(scene.farm.buttonUpgrade.OnMouseDown(new Vector2(0, 0)));
        Assert.Equal(0, calls);
        Assert.True(scene.farm.buttonUpgrade.OnMouseDown(new Vector2(1.5f, -3)));
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TextFitterScalesOnlyAWideText()
    {
        GameObject label = new GameObject("label");
        Text text = label.AddComponent<Text>();
        DNTextFitter fitter = label.AddComponent<DNTextFitter>();
        // A text narrower than 70 keeps scale 1; a wider one shrinks uniformly to 70 divided by
        // its preferred width, so a width of 140 would give 0.5 on both axes.
        fitter.maxWidth = 70;

        text.text = "narrow";
        fitter.Fit();
        Assert.Equal(1, label.transform.localScale.x);

        text.text = "a much wider text";
        fitter.Fit();
        Assert.Equal(70 / text.preferredWidth, label.transform.localScale.x, 4);
        Assert.Equal(70 / text.preferredWidth, label.transform.localScale.y, 4);
    }

    [Fact]
    public void CanvasPanelFollowsTheScreenArea()
    {
        GameObject canvas = new GameObject("canvas");
        SetCanvasBounds bounds = canvas.AddComponent<SetCanvasBounds>();
        bounds.panel = canvas.AddComponent<RectTransform>();
        // The anchors start at the centre so that a single Update visibly moves them to span 0 to
        // 1 in this test.
        bounds.panel.anchorMin = bounds.panel.anchorMax = new Vector2(0.5f, 0.5f);

        // SendMessage calls Update by name, as the engine would each frame.
        canvas.SendMessage("Update");
        Assert.Equal(0, bounds.panel.anchorMin.x);
        Assert.Equal(0, bounds.panel.anchorMin.y);
        Assert.Equal(1, bounds.panel.anchorMax.x);
        Assert.Equal(1, bounds.panel.anchorMax.y);
    }

    [Fact]
    public void ShufflesKeepTheSameItems()
    {
        List<int> list = Enumerable.Range(0, 20).ToList();
        list.Shuffle();
        // Sorting the result back proves the shuffle only reorders, for both the list extension
        // and the Random extension on arrays.
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));

        int[] array = Enumerable.Range(0, 20).ToArray();
        new System.Random().Shuffle(array);
        Assert.Equal(Enumerable.Range(0, 20), array.OrderBy(i => i));
    }

    [Fact]
    public void TimerCallsBackAsManyTimesAsAskedThenDies()
    {
        int calls = 0;
        // Fires every 0.5 seconds, twice: 0.4 is too early, 0.6 in total gives the first call and
        // 1.2 in total the second, after which the timer reports itself dead.
        DNTimer timer = new DNTimer(() => calls++, 0.5f, 2);

        timer.UpdateLogic(0.4f);
        Assert.Equal(0, calls);
        timer.UpdateLogic(0.2f);
        Assert.Equal(1, calls);
        Assert.False(timer.IsDead());
        timer.UpdateLogic(0.6f);
        Assert.Equal(2, calls);
        Assert.True(timer.IsDead());
    }
}
