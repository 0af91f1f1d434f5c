<?xml version="1.0" encoding="UTF-8"?>
<!-- Turns a generated report (XML from the server) into the HTML page the client shows:
     the chart image (myImage), then each element with only leaf children as a table row,
     rows of the same name under one parent forming one table; other elements become headings. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" indent="yes"/>

  <xsl:template match="/">
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <!-- The document element (the client starts the transform on it) makes the page. -->
  <xsl:template match="/*">
    <html>
      <head>
        <title><xsl:value-of select="local-name()"/></title>
      </head>
      <body>
        <xsl:call-template name="content"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <xsl:call-template name="content"/>
  </xsl:template>

  <xsl:template name="content">
    <xsl:choose>
      <xsl:when test="not(*)">
        <p><b><xsl:value-of select="local-name()"/></b>: <xsl:value-of select="."/></p>
      </xsl:when>
      <xsl:otherwise>
        <h3><xsl:value-of select="local-name()"/></h3>
        <xsl:for-each select="@*">
          <p><b><xsl:value-of select="local-name()"/></b>: <xsl:value-of select="."/></p>
        </xsl:for-each>
        <xsl:for-each select="*">
          <xsl:choose>
            <xsl:when test="local-name() = 'myImage'">
              <xsl:if test="string(.)">
                <p><img src="{.}" alt="chart"/></p>
              </xsl:if>
            </xsl:when>
            <xsl:when test="not(*) and not(@*)">
              <p><b><xsl:value-of select="local-name()"/></b>: <xsl:value-of select="."/></p>
            </xsl:when>
            <xsl:when test="not(*/*)">
              <xsl:if test="not(preceding-sibling::*[local-name() = local-name(current())])">
                <table border="1" cellspacing="0" cellpadding="3">
                  <tr>
                    <xsl:for-each select="@*|*">
                      <th><xsl:value-of select="local-name()"/></th>
                    </xsl:for-each>
                  </tr>
                  <xsl:for-each select="../*[local-name() = local-name(current())]">
                    <tr>
                      <xsl:for-each select="@*|*">
                        <td><xsl:value-of select="."/></td>
                      </xsl:for-each>
                    </tr>
                  </xsl:for-each>
                </table>
              </xsl:if>
            </xsl:when>
            <xsl:otherwise>
              <xsl:apply-templates select="."/>
            </xsl:otherwise>
          </xsl:choose>
        </xsl:for-each>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
