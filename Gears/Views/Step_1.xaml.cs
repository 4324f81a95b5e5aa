/*
 * Runs one step of a gear-design flow. It shows one earlier result, chosen by
 * Data.Page1_nav_check, along with the pinion torque from Calculator.step1 and a design torque
 * that Calculator.step2 recomputes from the kd*kc entry. Field values are restored from
 * Gear_form_data.Page2 and written back there on PROCEED, before the stress calculation page is
 * pushed.
 */
using System;
using Gears.Services;
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InputKit.Shared.Controls;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1 : ContentPage
    {
		Label ans;
		private MyButton btn;
		private readonly int precision = 3;

		public Page1()
		{
			InitializeComponent();
			// afterAppearing runs first, so the switch and step1 below can replace the values it
			// restores.
			afterAppearing();
			
			labels.FadeTo(1, 150, Easing.CubicInOut);

			hstorque.Completed += (s, e) => { entry.Focus(); };
			entry.Completed += (s, e) => { entry.Unfocus(); };

			switch(Data.Page1_nav_check)
			{
				case 0:
					grr.Text = Calculator.RoundOff(Data.Ratio, precision).ToString();
					// Stores the rounded text shown on screen rather than the raw Data value, so a
					// later visit restores the same number.
					Gear_form_data.Page2.Ratio = Convert.ToDouble(grr.Text);
					gear_reduce.IsVisible = true;
					break;
				case 1:
					grpm.Text = Calculator.RoundOff(Data.G_rpm1, precision).ToString();
					Gear_form_data.Page2.G_rpm1 = Convert.ToDouble(grpm.Text);
					gear_rpm.IsVisible = true;
					break;
				case 2:
					prpm.Text = Calculator.RoundOff(Data.P_rpm1, precision).ToString();
					Gear_form_data.Page2.P_rpm1 = Convert.ToDouble(prpm.Text);
					pinion_rpm.IsVisible = true;
					break;
			}

			Calculator.step1();
			p_torque.Text = Calculator.RoundOff(Data.Pinion_torque, precision).ToString();

			// Subscribing before the entry text is set lets the two assignments below trigger the
			// first design-torque calculation.
			entry.TextChanged += Entry_TextChanged;

			// Setting "1" first means the next assignment raises TextChanged even when the
			// restored text equals the current text.
			entry.Text = "1";
			// A NaN Kd_kc means no value is saved yet, so the default 1.4 is used.
			entry.Text = Gear_form_data.Page2.Kd_kc.Equals(Double.NaN) ? "1.4" : Gear_form_data.Page2.Kd_kc.ToString();
			//Output Label
			ans = new Label
			{
				IsVisible = false,
				Text = "Design Torque: " + Data.Design_torque.ToString(Calculator.getprecision()),
				Margin = 5,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black
			};
			ans.FontSize = txt.FontSize;
			labels.Children.Add(ans);

			btn = new MyButton()
			{
				Text = "PROCEED",
				HorizontalOptions = LayoutOptions.Center,
				TextColor = Color.White,
				FontAttributes = FontAttributes.Bold,
				Margin = 5,
				CornerRadius = 20,
				BackgroundColor = Color.FromHex("#6ba3ff"),
				VerticalOptions = LayoutOptions.EndAndExpand,
				Padding = 10
			};
			btn.Clicked += btnClickedAsync;
			labels.Children.Add(btn);
		}

		public void afterAppearing()
		{
			if (!Gear_form_data.Page2.G_rpm1.Equals(Double.NaN)) 
            {
				grpm.Text = Gear_form_data.Page2.G_rpm1.ToString();
			}
			if (!Gear_form_data.Page2.P_rpm1.Equals(Double.NaN))
			{
				prpm.Text = Gear_form_data.Page2.P_rpm1.ToString();
			}
			if (!Gear_form_data.Page2.Ratio.Equals(Double.NaN)) 
            {
				grr.Text = Gear_form_data.Page2.Ratio.ToString();
            }
			if (!Gear_form_data.Page2.Hstorque.Equals(Double.NaN)) 
            {
				hstorque.Text = Gear_form_data.Page2.Hstorque.ToString();
            }
			if (!Gear_form_data.Page2.Pinion_torque.Equals(Double.NaN)) 
            {
				p_torque.Text = Gear_form_data.Page2.Pinion_torque.ToString();
            }
			if (!Gear_form_data.Page2.Kd_kc.Equals(Double.NaN)) 
            {
				entry.Text = Gear_form_data.Page2.Kd_kc.ToString();
            }
			if (!Gear_form_data.Page2.Pinion_torque.Equals(Double.NaN)) 
            {
				d_torque.Text = Gear_form_data.Page2.Design_torque.ToString();
            }
		}
		
		public async void btnClickedAsync(object sender, EventArgs e)
		{
			try
			{
				Gear_form_data.Page2.Hstorque = Convert.ToDouble(hstorque.Text);
				Gear_form_data.Page2.Pinion_torque = Convert.ToDouble(p_torque.Text);
				Gear_form_data.Page2.Kd_kc = Convert.ToDouble(entry.Text);
				Gear_form_data.Page2.Design_torque = Convert.ToDouble(d_torque.Text);

				await btn.ScaleTo(1.1, 150, Easing.CubicInOut);
				await btn.ScaleTo(1, 150, Easing.CubicInOut);

				await Navigation.PushAsync(new Stress_calculation(), true);
			}
			catch (Exception)
			{
				await DisplayAlert("Exception", "Invalid value of higher starting torque or kd*kc.", "Okay");
			}
		}

		private void Entry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Invalid starting-torque text leaves the previous Data.Hstorque in place for step2.
			try { Data.Hstorque = Convert.ToDouble(hstorque.Text); }
			catch (Exception) { }

			// Text that is empty or a lone "." cannot be parsed yet, so the result is hidden
			// instead.
			if (e.NewTextValue.Equals("") || e.NewTextValue.Equals("."))
			{
				d_torque.IsVisible = false;
				return;
			}
			try
			{
				// A leading or trailing dot is padded with "0", so ".5" becomes "0.5" and "2."
				// becomes "2.0".
				if (e.NewTextValue[0] == '.')
				{
					Data.Kd_kc = Convert.ToDouble("0" + e.NewTextValue);
				}
				else if (e.NewTextValue[e.NewTextValue.Length - 1] == '.')
				{
					Data.Kd_kc = Convert.ToDouble(e.NewTextValue + "0");
				}
				else
				{
					Data.Kd_kc = Convert.ToDouble(e.NewTextValue);
				}
			}
			catch (FormatException)
			{
				d_torque.IsVisible = false;
				return;
			}

			// step2 reads Data.Hstorque and Data.Kd_kc, which were set above, and writes
			// Data.Design_torque.
			Calculator.step2();
			d_torque.Text = Calculator.RoundOff(Data.Design_torque, precision).ToString();
			d_torque.IsVisible = true;
		}

		private void hstorque_TextChanged(object sender, TextChangedEventArgs e)
		{
			try { Data.Hstorque = Convert.ToDouble(hstorque.Text); }
			catch (Exception) { }

			// Switching through "1" and back makes Entry_TextChanged run again, so the design
			// torque follows the new starting torque. If the entry already holds "1", neither
			// assignment changes the text, so no TextChanged event is raised.
			string copy = entry.Text;
			entry.Text = "1";
			entry.Text = copy;
		}
    }
}
