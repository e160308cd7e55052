# Builds each ShowHotel page into the bin/ of its own application and serves both behind nginx.
MCS = mcs -target:library -r:System.Web.dll -r:System.Data.dll -r:System.Drawing.dll -r:System.Configuration.dll
SITE = http://127.0.0.1:8080

all: web/bin/ShowHotel.dll web2/bin/ShowHotel.dll

web/bin/ShowHotel.dll: src/showhotel.aspx.cs src/ShowHotel.aspx.designer.cs src/CommonConnection.cs
	mkdir -p web/bin
	$(MCS) -out:$@ $^

web2/bin/ShowHotel.dll: src/ShowHotel.2.aspx.cs src/ShowHotel.aspx.designer.cs src/CommonConnection.cs src/Database.cs
	mkdir -p web2/bin
	$(MCS) -out:$@ $^

start: all stop
	mkdir -p run/tmp
	python3 stubs/sqlserver.py > run/sqlserver.log 2>&1 & echo $$! > run/sqlserver.pid
	fastcgi-mono-server4 /applications=/:$(CURDIR)/web,/2:$(CURDIR)/web2 /socket=tcp:127.0.0.1:9000 \
		> run/fastcgi.log 2>&1 & echo $$! > run/fastcgi.pid
	nginx -p $(CURDIR)/run/ -c $(CURDIR)/nginx.conf
	n=0; until python3 -c "import socket, urllib.request; socket.create_connection(('127.0.0.1', 1433)).close(); \
		urllib.request.urlopen('$(SITE)/style/newstyle.css')" 2>/dev/null; do \
		n=$$((n + 1)); [ $$n -lt 120 ] || { tail run/*.log; exit 1; }; sleep 1; done
	@echo "Site: $(SITE)/AdminLogin.aspx (page A: $(SITE)/ShowHotel.aspx), $(SITE)/2/Login.aspx (page B: $(SITE)/2/ShowHotel.aspx)"

stop:
	if [ -f run/nginx.pid ]; then nginx -p $(CURDIR)/run/ -c $(CURDIR)/nginx.conf -s stop; fi
	for name in fastcgi sqlserver; do if [ -f run/$$name.pid ]; then pid=`cat run/$$name.pid`; kill $$pid; \
		while kill -0 $$pid 2>/dev/null; do sleep 1; done; rm run/$$name.pid; fi; done
	while [ -f run/nginx.pid ]; do sleep 1; done

test: all
	pytest-3 -q tests

.PHONY: all start stop test
