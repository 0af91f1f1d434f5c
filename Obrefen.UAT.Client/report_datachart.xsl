<?xml version="1.0" encoding="UTF-8"?>
<!-- Turns a generated report (XML from the server, shape in 009's CReportBuilder) into the HTML page
     the client shows: title, template, period, the chart image named by myImage (when not empty),
     and per section its table of records under the server's column texts and its named totals. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" indent="yes"/>

  <xsl:template match="/report">
    <html>
      <head>
        <title><xsl:value-of select="title"/></title>
        <style>
          body { font-family: sans-serif; font-size: 10pt; }
          table { border-collapse: collapse; margin-bottom: 8px; }
          th, td { border: 1px solid #999; padding: 2px 6px; }
          th { background: #ddd; }
        </style>
      </head>
      <body>
        <h2><xsl:value-of select="title"/></h2>
        <p><xsl:value-of select="template"/></p>
        <p><xsl:value-of select="from"/> - <xsl:value-of select="to"/></p>
        <xsl:if test="string(myImage) != ''">
          <p><img src="{myImage}" alt="{title}"/></p>
        </xsl:if>
        <xsl:for-each select="section">
          <h3><xsl:value-of select="@name"/></h3>
          <xsl:if test="columns">
            <table>
              <tr><xsl:for-each select="columns/column"><th><xsl:value-of select="."/></th></xsl:for-each></tr>
              <xsl:for-each select="row">
                <tr><xsl:for-each select="value"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
              </xsl:for-each>
            </table>
          </xsl:if>
          <table>
            <xsl:for-each select="summary/total">
              <tr><th><xsl:value-of select="@name"/></th><td><xsl:value-of select="."/></td></tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
