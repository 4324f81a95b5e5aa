/*
 * Runs an iterative gear-design step: when Calculator.NewVals() returns 1, a background thread
 * repeatedly recomputes Kd·Kc, design torque and gear width from a user-chosen zi, and parks
 * between passes until the user confirms the next zi. Otherwise the current values are shown once
 * and the user can move straight on. The worker thread and the continue button hand control back
 * and forth through Thread.Interrupt. The display method posts the shared Data values to the UI
 * thread, and proceed opens FormFactor.
 */
using System;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gears.Models;
using Gears.Services;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step6 : ContentPage
    {
        /// <summary>
        /// Completed recalculation passes, shown in itr_count.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// The worker running loop; continue_ClickedAsync interrupts it to start each pass.
        /// </summary>
        Thread sleepingThread;
        /// <summary>
        /// Latest Kd·Kc product; it is compared with the previous Data.Kd_kc to decide whether to
        /// stop.
        /// </summary>
        double new_kd_kc;
        /// <summary>
        /// Decimal places passed to Calculator.RoundOff for every displayed value.
        /// </summary>
        readonly int precision = 3;
        bool flag = true;

        public Step6()
        {
            InitializeComponent();

            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            new_kd_kc = Data.Kd * Data.Kc;

            zi.Completed += (s, e) =>
            {
                zi.Unfocus();
            };

            // Only a return of 1 starts the iterative path; any other value shows the results
            // directly.
            if (Calculator.NewVals() == 1)
            {
                sleepingThread = new Thread(loop);
                sleepingThread.Start();
            }
            else
            {
                invisible.IsVisible = true;
                proceed.IsVisible = true;
                display();
            }
        }

        void loop()
        {
            counter = 0;

            // This local hides the field of the same name, so only this local controls the loop.
            var flag = true;

            new_kd_kc = Data.Kd * Data.Kc;

            display();

            while (flag)
            {
                // Stores the previous product so the comparison after recalculation measures the
                // change.
                Data.Kd_kc = new_kd_kc;

                Data.Design_torque = Data.Pinion_torque * Data.Kd_kc;

                // Suggests zi from pinion velocity. For example, 5 m/s falls in [3,8) and proposes
                // 0.6. Velocities in none of the ranges leave the label and entry unchanged.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (Data.Pinion_velocity1.CompareTo(0) == 0)
                    {
                        zi_label.Text = "Initial guess of zi is recommended to be 0.34";
                        zi.Text = "0.34";
                    }
                    else if (Data.Pinion_velocity1.CompareTo(1) >= 0 && Data.Pinion_velocity1.CompareTo(3) < 0)
                    {
                        zi_label.Text = "zi should be upto 1.0 as Pinion Velocity lies in the interval [1,3) m/s";
                        zi.Text = "1.0";
                    }
                    else if (Data.Pinion_velocity1.CompareTo(3) >= 0 && Data.Pinion_velocity1.CompareTo(8) < 0)
                    {
                        zi_label.Text = "zi should be upto 0.6 as Pinion Velocity lies in the interval [3,8) m/s";
                        zi.Text = "0.6";
                    }
                    else if (Data.Pinion_velocity1.CompareTo(8) >= 0 && Data.Pinion_velocity1.CompareTo(25) <= 0)
                    {
                        zi_label.Text = "zi should be upto 0.3 as Pinion Velocity lies in the interval [8,25) m/s";
                        zi.Text = "0.3";
                    }

                    zi_label.IsVisible = true;
                    widthRatio.IsVisible = true;

                    await continue_loop.FadeTo(1, 300);

                    continue_loop.IsVisible = true;
                });

                try
                {
                    // Parks the worker until continue_ClickedAsync calls Interrupt. An interrupt
                    // that arrives before the sleep begins is delivered when the thread next
                    // blocks, so a click is not lost.
                    Thread.Sleep(Timeout.Infinite);
                }
                catch (ThreadInterruptedException)
                {
                    // do nothing
                }
                catch (ThreadAbortException)
                {
                    Console.WriteLine("Thread '{0}' aborted.", Thread.CurrentThread.Name);
                }

                Calculator.step4();

                Calculator.Calc_kd();
                Calculator.SetThita();
                Calculator.SetPhi();
                Calculator.Setkc();

                // B is computed after the new product, using whatever Data.Zi holds.
                new_kd_kc = Data.Kd * Data.Kc;

                Data.B = Data.Zi * Data.CentreDistance;

                display();

                counter++;

                // Stops once the product no longer rises. For example, a previous value of 1.5 and
                // a new value of 1.4 ends the loop.
                if (new_kd_kc <= Data.Kd_kc)
                {
                    flag = false;
                }
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                itr_label.Text = "New values obtained in:";
                proceed.IsVisible = true;
            });
        }

        async void proceed_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);

                await Navigation.PushAsync(new FormFactor(), true);
            }
            catch (Exception err)
            {
                await DisplayAlert("title", err.ToString(), "ok");
            }
        }

        async void continue_ClickedAsync(object sender, EventArgs e)
        {
            zi_label.IsVisible = false;
            widthRatio.IsVisible = false;

            await continue_loop.FadeTo(0, 300);

            continue_loop.IsVisible = false;

            try
            {
                // If parsing fails, the alert is not awaited and Data.Zi keeps its earlier value.
                // The worker is still released below.
                Data.Zi = Convert.ToDouble(zi.Text);
            }
            catch (Exception)
            {
                DisplayAlert("Exception", "Invalid value of zi.", "Okay");
            }
            
            sleepingThread.Interrupt();
        }

        void display()
        {
            // The lambda reads the fields when it runs on the UI thread, not when display is
            // called.
            Device.BeginInvokeOnMainThread(() =>
            {
                itr_count.Text = counter.ToString();
                kdkc.Text = Calculator.RoundOff(new_kd_kc, precision).ToString();
                design_torque.Text = Calculator.RoundOff(Data.Design_torque, precision).ToString();
                cd.Text = Calculator.RoundOff(Data.CentreDistance, precision).ToString();
                pd.Text = Calculator.RoundOff(Data.Pinion_diameter1, precision).ToString();
                pv.Text = Calculator.RoundOff(Data.Pinion_velocity1, precision).ToString();
                gear_thickness.Text = Calculator.RoundOff(Data.B, precision).ToString();
            });
        }
    }
}
