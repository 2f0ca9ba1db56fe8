/*
 * Shows a customer's total freight charge from the Northwind Orders table when the button is
 * clicked, writing the amount or a message into the label. The click handler builds a
 * parameterized query from the text box, opens a connection from the configured connection string,
 * reads one summed value and closes the connection in finally.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace NWFreight
{

    public class Default : Page
    {
        protected HtmlForm frmDefault;
        protected TextBox txtCustomerID;
        protected Button btnBalance;
        protected Label lblResult;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnBalance_Click(object sender, EventArgs e)
        {
            // configure command
            SqlCommand cmd = new SqlCommand()
            {
                // SQL statement to retrieve freight total
                CommandText = "SELECT SUM(Freight) AS Freight from Orders " +
                   "WHERE CustomerID = @CustomerID",

                // SQL statement specifies table
                CommandType = CommandType.Text,

                // set connection to use for this command
                Connection = new SqlConnection(
                ConfigurationManager.ConnectionStrings["Northwind"].ConnectionString)
            };
            // The typed ID goes in as a parameter rather than being pasted into the SQL text.
            cmd.Parameters.AddWithValue("@CustomerID", txtCustomerID.Text);

            try
            {
                //open connection
                cmd.Connection.Open();

                // create data reader
                SqlDataReader reader = cmd.ExecuteReader();

                // retrieve row from reader
                if (reader.Read() && reader["Freight"] != DBNull.Value)
                {
                    // The n format adds thousands separators and two decimals, so 1234.5 shows as
                    // 1,234.50 in en-US culture.
                    lblResult.Text = string.Format(
                    "Customer {0} has a freight total of ${1:n}",
          HttpUtility.HtmlEncode(txtCustomerID.Text), reader["Freight"]);

                }
                else // customer not found
                {
                    lblResult.Text = string.Format(
                      "Customer {0} not found or has no orders", HttpUtility.HtmlEncode(txtCustomerID.Text));
                }
            }
            catch (Exception ex)
            {
                lblResult.Text = HttpUtility.HtmlEncode(ex.Message);
            }
            finally
            {
                // Runs whether the query succeeded or threw.
                cmd.Connection.Close(); // make sure connection is closed
            }

        }
    }
}
